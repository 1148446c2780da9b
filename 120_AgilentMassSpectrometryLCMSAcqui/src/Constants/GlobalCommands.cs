/*
 * String identifiers for commands. Most take the form pane name, dot, action name: for example
 * "MethodPane.SaveMethod" names the SaveMethod action of the method pane. They are grouped by
 * console, sample run, worklist, method and pane report commands. Matching code must use these
 * values exactly, since every identifier is an ordinary case-sensitive string.
 */
using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Constants
{
    /// <summary>Contact Actions</summary>
    static class GlobalCommands
    {
        //console
        public const string LockedMode = "Console.LockedMode";

        // samples.
        public const string RunSample = "SampleRunPane.RunSample";
        public const string RunWorklist = "WorklistPane.RunWorklist";
        public const string Console_SampleRunPane = "Console.SampleRunPane";
        /// <summary>
        /// Stop exists under two prefixes, Console and SampleRunPane, so the same action has
        /// separate identifiers for each place it is raised from.
        /// </summary>
        public const string Console_StopRun = "Console.Stop";
        public const string SampleRun_StopRun = "SampleRunPane.Stop";
        public const string PauseWorklist = "WorklistPane.PauseWorklist";

        // Worklist.
        public const string NewWorklist = "WorklistPane.NewWorklist";
        public const string OpenWorklist = "WorklistPane.OpenWorklist";
        public const string SaveWorklist = "WorklistPane.SaveWorklist";
        public const string SaveAsWorklist = "WorklistPane.SaveAsWorklist";
        public const string GenerateWorklistReport = "WorklistPane.GenerateReport";


        // method
        public const string NewMethod = "MethodPane.NewMethod";
        public const string LoadMethod = "MethodPane.LoadMethod";
        public const string SaveMethod = "MethodPane.SaveMethod";
        public const string SaveAsMethod = "MethodPane.SaveAsMethod";
        public const string ApplyMethod = "MethodPane.ApplyMethod";
        public const string ResetMethod = "MethodPane.ResetMethod";
        public const string DisplayMethodOffline = "MethodPane.DisplayMethodOffline";
        /// <summary>
        /// Several panes share the GenerateReport action name, and only the prefix tells these
        /// report commands apart.
        /// </summary>
        public const string GenerateMethodReport = "MethodPane.GenerateReport";
        public const string LaunchAuditTrail = "MethodPane.LaunchAuditTrail";

        public const string GenerateISPReport = "InstrStatusPane.GenerateReport";

        public const string LoadActulsSetup = "ActualsPane.Setup";

        public const string GenerateChromReport = "ChromatogramPane.GenerateReport";
        

        /// <summary>
        /// Unlike the other identifiers, this value has no pane prefix or dot.
        /// </summary>
        public const string NO_EVENT_MESSAGES = "NoEventMessages";

    }
}
