/*
 * Gives each shell command a fixed string ID of the form "Pane.Action", so panes and the shell
 * refer to a command by one shared name rather than by repeated literal text. The part before the
 * dot names the owning pane or the console, which keeps same-named actions apart: GenerateReport
 * appears under WorklistPane, MethodPane, InstrStatusPane and ChromatogramPane. Every member is a
 * const, so its value is fixed at compile time in any code that uses it.
 */
using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Constants
{
    /// <summary>
    /// The class defines the global commands that could be shared among various client panes 
    /// </summary>
    static class GlobalCommands
    {
        #region NOTE-DO-NOT CHANGE THIS PRESERVE THIS   
        // NOTE that UI commands that go into the shell XML file should always be defined as strings to the shell,
        // because of a bug in the JIT that during Debug session it incorrectly computes switch(string) statement results.
        #endregion

        #region Qualitative Methods related commands
        public const string LockedMode = "Console.LockedMode";
        #endregion
        #region Sample Run pane related commands
        public const string RunSample = "SampleRunPane.RunSample";
        #endregion

        #region Worklist pane related commands
        public const string RunWorklist = "WorklistPane.RunWorklist";
        #endregion

        #region Global Run related commands
        /// <summary>
        /// Stopping a run has two IDs, one raised from the console and one from the sample run
        /// pane, so a handler meant for both must check both values.
        /// </summary>
        public const string Console_SampleRunPane = "Console.SampleRunPane";
        public const string Console_StopRun = "Console.Stop";
        public const string SampleRun_StopRun = "SampleRunPane.Stop";
        public const string PauseWorklist = "WorklistPane.PauseWorklist";
        #endregion

        #region Worklist specific commands
        public const string NewWorklist = "WorklistPane.NewWorklist";
        public const string OpenWorklist = "WorklistPane.OpenWorklist";
        public const string SaveWorklist = "WorklistPane.SaveWorklist";
        public const string SaveAsWorklist = "WorklistPane.SaveAsWorklist";
        public const string GenerateWorklistReport = "WorklistPane.GenerateReport";
        #endregion Worklist specific commands

        #region Method Specific commands
        public const string NewMethod = "MethodPane.NewMethod";
        public const string LoadMethod = "MethodPane.LoadMethod";
        public const string SaveMethod = "MethodPane.SaveMethod";
        public const string SaveAsMethod = "MethodPane.SaveAsMethod";
        public const string ApplyMethod = "MethodPane.ApplyMethod";
        public const string ResetMethod = "MethodPane.ResetMethod";
        public const string DisplayMethodOffline = "MethodPane.DisplayMethodOffline";
        public const string GenerateMethodReport = "MethodPane.GenerateReport";
        public const string LaunchAuditTrail = "MethodPane.LaunchAuditTrail";

        #endregion

        #region Instrument Status specific commands
        public const string GenerateISPReport = "InstrStatusPane.GenerateReport";
        #endregion

        #region Actuals Pane specific commands
        /// <summary>
        /// The constant's name and its value differ, and any comparison sees only the value
        /// "ActualsPane.Setup".
        /// </summary>
        public const string LoadActulsSetup = "ActualsPane.Setup";
        #endregion

        #region chromatogram Pane specific commands
        /// <summary>
        /// Same text as ContextActions.COMMANDE_GENERATE_REPORT, so either constant names the same
        /// command.
        /// </summary>
        public const string GenerateChromReport = "ChromatogramPane.GenerateReport";
        #endregion

        #region Actuals messages pane specific command
        /// <summary>
        /// The only value here without a pane prefix.
        /// </summary>
        public const string NO_EVENT_MESSAGES = "NoEventMessages";
        #endregion
    }
}
