/*
 * Run states valued 0 to 4; an unset value defaults to eRIdle.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    public enum SCICAdapterRunStates
    {
        eRIdle = 0,
        eRPrerun = 1,
        eRRun = 2,
        eRStandby = 3,
        eRRunStopped = 4
    }
}
