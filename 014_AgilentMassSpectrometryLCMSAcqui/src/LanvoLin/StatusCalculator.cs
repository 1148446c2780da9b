// using Agilent.RapidControl.Errors; (nothing of this outside namespace is used here, and it is not present)
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public static class StatusCalculator
    {
        /// <summary>
        /// Folds the four device states into one status by priority. Any connection state other
        /// than connected gives Offline; after that a sticky error gives Error, then not ready
        /// gives NotReady, and only then does the run state decide. For example, a connected device
        /// with a sticky error that is running yields Error, not Running.
        /// </summary>
        public static CombinedInstrumentStatus Calc(CommonEnum.DeviceReadyStates notreadystate, CommonEnum.DeviceErrorStates errorstate,
             CommonEnum.DeviceRunStates runstate, CommonEnum.DeviceConnectionStates connectionstate)
        {
            if (connectionstate != CommonEnum.DeviceConnectionStates.DeviceConnectionStateConnected)
            {
                return CombinedInstrumentStatus.Offline;
            }

            // Only the sticky error value counts here. Every other error state falls through to
            // the ready and run checks.
            if (errorstate == CommonEnum.DeviceErrorStates.DeviceErrorStateStickyError)
            {
                return CombinedInstrumentStatus.Error;
            }
            else if (notreadystate == CommonEnum.DeviceReadyStates.DeviceReadyStateNotReady)
            {
                return CombinedInstrumentStatus.NotReady;
            }
            else
            {
                // Each listed run state maps to the combined status of the same name.
                switch (runstate)
                {
                    case CommonEnum.DeviceRunStates.DeviceRunStateStandby:
                        return CombinedInstrumentStatus.Standby;
                    case CommonEnum.DeviceRunStates.DeviceRunStatePostrun:
                        return CombinedInstrumentStatus.Postrun;
                    case CommonEnum.DeviceRunStates.DeviceRunStatePrerun:
                        return CombinedInstrumentStatus.Prerun;
                    case CommonEnum.DeviceRunStates.DeviceRunStatePreparing:
                        return CombinedInstrumentStatus.Preparing;
                    case CommonEnum.DeviceRunStates.DeviceRunStateInjecting:
                        return CombinedInstrumentStatus.Injecting;
                    case CommonEnum.DeviceRunStates.DeviceRunStateRunning:
                        return CombinedInstrumentStatus.Running;
                    case CommonEnum.DeviceRunStates.DeviceRunStateReady:
                        return CombinedInstrumentStatus.Ready;
                    // Any run state not listed above is reported as Preparing.
                    default:
                        return CombinedInstrumentStatus.Preparing;
                }
            }
        }
    }
}
