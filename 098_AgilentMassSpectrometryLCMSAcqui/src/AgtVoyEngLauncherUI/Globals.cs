/*
 * Holds the trace module key, the process names checked before shutdown, and the balloon tip
 * duration in milliseconds.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyEngLauncherUI
{
    internal class Globals
    {
        internal const string TRACE_KEY = "LauncherUI";

        internal const string CONSOLE_EXE_NAME = "AgtMassHunterAcquisition";
        internal const string STUDY_MANAGER_EXE_NAME = "AgtStudyManager";

        internal const int BALLOON_TOOLTIP_TIMEOUT = 10000;

    }

}
