using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Constants
{
    /// <summary>
    /// This class contains all the commands internal to Acquisition application.
    /// </summary>
    internal static class GlobalCommands
    {
        /// <summary>
        /// Command ids take the form Owner.Command, where Owner is the pane or console that handles
        /// the command.
        /// </summary>
        public const string LockedMode = "Console.LockedMode";
        public const string RunSample = "SampleRunPane.RunSample";

        /// <summary>
        /// Handlers look up commands by these exact strings, so changing a value breaks every
        /// sender or receiver that still uses the old one.
        /// </summary>
        public const string RunWorklist = "WorklistPane.RunWorklist";

        // Console mode UI string in SampleRunPane: run sample grid
        public const string Console_SampleRunPane = "Console.SampleRunPane";
        // Console mode UI string in SampleRunPane: stop sample button
        public const string Console_StopRun = "Console.Stop";

        //Sample Run Pane UI strings in SampleRunPane.
        public const string SampleRun_StopRun = "SampleRunPane.Stop";

        public const string PauseWorklist = "WorklistPane.PauseWorklist";

        //Worklist Commands
        public const string NewWorklist = "WorklistPane.NewWorklist";
        public const string OpenWorklist = "WorklistPane.OpenWorklist";
        public const string SaveWorklist = "WorklistPane.SaveWorklist";

        public const string SaveAsWorklist = "WorklistPane.SaveAsWorklist";
        public const string GenerateWorklistReport = "WorklistPane.GenerateReport";


        //Method commands.

        public const string NewMethod = "MethodPane.NewMethod";
        public const string LoadMethod = "MethodPane.LoadMethod";
        public const string SaveMethod = "MethodPane.SaveMethod";
        public const string SaveAsMethod = "MethodPane.SaveAsMethod";
        public const string ApplyMethod = "MethodPane.ApplyMethod";
        public const string ResetMethod = "MethodPane.ResetMethod";
        public const string DisplayMethodOffline = "MethodPane.DisplayMethodOffline";
        public const string GenerateMethodReport = "MethodPane.GenerateReport";
        public const string LaunchAuditTrail = "MethodPane.LaunchAuditTrail";

        //Instrument Settings/Status commands
        public const string GenerateISPReport = "InstrStatusPane.GenerateReport";

        //Actual/Parameters commands
        public const string LoadActulsSetup = "ActualsPane.Setup";

        //Chromatogram Pane command
        public const string GenerateChromReport = "ChromatogramPane.GenerateReport";

        //Event Watcher mode constants
        public const string NO_EVENT_MESSAGES = "NoEventMessages";
    }
}
