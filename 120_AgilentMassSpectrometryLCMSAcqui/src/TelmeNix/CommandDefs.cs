/*
 * Groups the method command names and the method pane context action identifiers.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    internal static class Commands
    {
        public const string NewAcquisitionMethod = "NewAcquisitionMethod";
        public const string LoadAcquisitionMethod = "LoadAcquisitionMethod";
        public const string SaveAcquisitionMethod = "SaveAcquisitionMethod";
        public const string SaveAsAcquisitionMethod = "SaveAsAcquisitionMethod";
        /// <summary>
        /// The constant name and its string value differ, so code must compare against the value.
        /// </summary>
        public const string ApplyAcquisitionMethod = "ApplyAsAcquisitionMethod";
        public const string GenerateReport = "GenerateReport";
    }

    internal static class ContextActions
    {
        /// <summary>
        /// These values repeat the MethodPane entries of GlobalCommands, but they are separate
        /// constants, so editing one set leaves the other unchanged.
        /// </summary>
        public const string NewMethod = "MethodPane.NewMethod";
        public const string LoadMethod = "MethodPane.LoadMethod";
        public const string SaveMethod = "MethodPane.SaveMethod";
        public const string SaveAsMethod = "MethodPane.SaveAsMethod";
        public const string ApplyMethod = "MethodPane.ApplyMethod";
        /// <summary>
        /// Unlike the other entries, these two use an upper-case "MEP." prefix.
        /// </summary>
        public const string EnableLCMethodUI = "MEP.ENABLELCSPUI";
        public const string EnableMSMethodUI = "MEP.ENABLEMSSPUI";
        public const string GenerateReport = "MethodPane.GenerateReport";
    }
}
