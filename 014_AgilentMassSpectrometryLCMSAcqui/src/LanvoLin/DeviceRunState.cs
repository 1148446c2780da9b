// using Agilent.RapidControl.Errors; (nothing of this outside namespace is used here, and it is not present)
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// Pairs a run-state enum with its text; the combined status uses the enum alone.
    /// </summary>
    public class DeviceRunState
    {
        private CommonEnum.DeviceRunStates mRunState;
        private string mRunStateText;

        public DeviceRunState(CommonEnum.DeviceRunStates status, string sRunText)
        {
            mRunState = status;
            mRunStateText = sRunText;
        }

        public CommonEnum.DeviceRunStates StateEnum
        {
            get { return mRunState; }
        }

        /// <summary>
        /// Never read by the combined status, so this text does not appear in its reason.
        /// </summary>
        public string RunStateText
        {
            get { return mRunStateText; }
        }
    }
}
