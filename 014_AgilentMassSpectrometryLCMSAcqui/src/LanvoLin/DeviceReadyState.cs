// using Agilent.RapidControl.Errors; (nothing of this outside namespace is used here, and it is not present)
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// Pairs a ready-state enum with its not-ready text; the text is what the combined status lists
    /// as a reason.
    /// </summary>
    public class DeviceReadyState
    {
        private CommonEnum.DeviceReadyStates mReadyState;
        private string mReadyStateText;

        public DeviceReadyState(CommonEnum.DeviceReadyStates status, string readyStateText)
        {
            mReadyState = status;
            mReadyStateText = readyStateText;
        }


        public CommonEnum.DeviceReadyStates StateEnum
        {
            get { return mReadyState; }
        }

        /// <summary>
        /// An empty or null text counts as no reason, whatever the enum says.
        /// </summary>
        public string NotReadyTezt
        {
            get { return mReadyStateText; }
        }

    }
}
