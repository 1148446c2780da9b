/*
 * Declares the SelectionPolicy enum and internal constants for the add-multiple-samples tool: a
 * trace key, a tray key, method-type texts, a command number and a help ID.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    enum SelectionPolicy
    {
        RowMajor,

        ColumnMajor,

        Serpentine
    }

    static class Globals
    {
        internal const string TRACE_KEY = "AddMultipleSamples";
        internal const string SELECT_TRAY_KEY = "SelectTray";
        internal const string COLON = ":";
        /// <summary>
        /// These three texts equal the method execution types in SharedWorklistStrings and must
        /// stay equal to them.
        /// </summary>
        internal const string ACQ_ONLY = "Acquisition Only";
        internal const string DA_ONLY = "DA Only";
        internal const string BOTH_ACQ_DA = "Both Acquisition and DA";
        internal const int XCMD_VALIDATE_INJVOL = 1002;
        //Help ID for Multiple sample tool
        internal const string HLP_WORKLIST_ADD_MULTI_SAMPLES = "56146";
        internal const string CE_TRAY_NAME = "50 vials";
    }
}
