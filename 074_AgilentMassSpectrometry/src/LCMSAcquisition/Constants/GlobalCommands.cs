using System;

/// <summary>
/// Contains the global command names used by the console panes.
/// </summary>
namespace Agilent.MassSpectrometry.LCMSAcquisition.Constants
{
    /// <summary>
    /// Contains the global command names used by the console panes.
    /// </summary>
    internal static class GlobalCommands
    {
        /// <summary>
        /// Command names follow Pane.Action; panes dispatch on the exact text.
        /// </summary>
        public const string LockedMode = "Console.LockedMode";
        /// <summary>
        /// Run Sample task
        /// </summary>
        public const string RunSample = "SampleRunPane.RunSample";

        /// <summary>
        /// Run worklist task
        /// </summary>
        public const string RunWorklist = "WorklistPane.RunWorklist";

        // Console Command Names and parameters.

        /// <summary>
        /// Switch console to sample run pane.
        /// </summary>
        public const string Console_SampleRunPane = "Console.SampleRunPane";
        
        /// <summary>
        /// Stop runs in the console.
        /// </summary>
        public const string Console_StopRun = "Console.Stop";

        // Worklist Tab Commands and parameters.

        /// <summary>
        /// Stop worklist run from sample run pane.
        /// </summary>
        public const string SampleRun_StopRun = "SampleRunPane.Stop";

        /// <summary>
        /// Pause worklist run from worklist pane.
        /// </summary>
        public const string PauseWorklist ="WorklistPane.PauseWorklist";

        /// <summary>
        /// New worklist from worklist pane.
        /// </summary>
        public const string NewWorklist = "WorklistPane.NewWorklist";

        /// <summary>
        /// Open worklist from worklist pane.
        /// </summary>
        public const string OpenWorklist = "WorklistPane.OpenWorklist";

        /// <summary>
        /// Save worklist from worklist pane.
        /// </summary>
        public const string SaveWorklist = "WorklistPane.SaveWorklist";

        /// <summary>
        /// Save as new worklist from worklist pane.
        /// </summary>
        public const string SaveAsWorklist = "WorklistPane.SaveAsWorklist";

        /// <summary>
        /// Generate Report for Worklist
        /// </summary>
        public const string GenerateWorklistReport = "WorklistPane.GenerateReport";

        // Method Tab Command and parameters

        /// <summary>
        /// New Method from Method pane.
        /// </summary>
        public const string NewMethod = "MethodPane.NewMethod";

        /// <summary>
        /// Load Method from Method pane.
        /// </summary>
        public const string LoadMethod = "MethodPane.LoadMethod";

        /// <summary>
        /// Save Method from Method pane.
        /// </summary>
        public const string SaveMethod = "MethodPane.SaveMethod";

        /// <summary>
        /// Save As new Method from Method pane.
        /// </summary>
        public const string SaveAsMethod = "MethodPane.SaveAsMethod";

        /// <summary>
        /// Apply Method from Method pane.
        /// </summary>
        public const string ApplyMethod = "MethodPane.ApplyMethod";

        /// <summary>
        /// Reset Method from Method pane.
        /// </summary>
        public const string ResetMethod = "MethodPane.ResetMethod";

        /// <summary>
        /// Display Method offline from Method pane.
        /// </summary>
        public const string DisplayMethodOffline = "MethodPane.DisplayMethodOffline";

        /// <summary>
        /// Generate Report for Method
        /// </summary>
        public const string GenerateMethodReport = "MethodPane.GenerateReport";

        /// <summary>
        /// Opens the audit trail from the method pane.
        /// </summary>
        public const string LaunchAuditTrail = "MethodPane.LaunchAuditTrail";

        /// <summary>
        /// Generate Report for ISP
        /// </summary>
        public const string GenerateISPReport = "InstrStatusPane.GenerateReport";

        /// <summary>
        /// Load Setup from Actuals Pane
        /// </summary>
        public const string LoadActulsSetup = "ActualsPane.Setup";

        /// <summary>
        /// Report command for the chromatogram pane.
        /// </summary>
        public const string GenerateChromReport = "ChromatogramPane.GenerateReport";

        /// <summary>
        /// Event message constant that is to be replaced
        /// </summary>
        public const string NO_EVENT_MESSAGES = "NoEventMessages";
  
    }

   
}
