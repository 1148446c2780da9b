// using Agilent.RapidControl.Errors; (nothing of this outside namespace is used here, and it is not present)
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// Pairs a device error state from CommonEnum with a free text, both fixed at construction.
    /// TallalorVoyCombinedInstrumentStatus reads StateEnum, where only the sticky error value
    /// changes the combined status. It also reads ErrorStateText, which comes first in the status
    /// reason when not empty.
    /// </summary>
    public class DeviceErrorState
    {
        private CommonEnum.DeviceErrorStates mErrorState;
        private string mErrorStateText;

        public DeviceErrorState(CommonEnum.DeviceErrorStates status, string errorText)
        {
            mErrorState = status;
            mErrorStateText = errorText;
        }

        public CommonEnum.DeviceErrorStates StateEnum
        {
            get { return mErrorState; }
        }

        public string ErrorStateText
        {
            get { return mErrorStateText; }
        }
    }
}
