// using Agilent.RapidControl.Errors; (nothing of this outside namespace is used here, and it is not present)
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// Pairs a connection-state enum with its text; any state other than connected makes the module
    /// Offline.
    /// </summary>
    public class DeviceConnectionState
    {
        private CommonEnum.DeviceConnectionStates mConnState;
        private string mConnStateText;

        public DeviceConnectionState(CommonEnum.DeviceConnectionStates status, string sConnText)
        {
            mConnState = status;
            mConnStateText = sConnText;
        }

        public CommonEnum.DeviceConnectionStates StateEnum
        {
            get { return mConnState; }
        }

        /// <summary>
        /// An empty or null value adds no connection reason to the combined status text.
        /// </summary>
        public string ConnectionStateText
        {
            get { return mConnStateText; }
        }
    }
}
