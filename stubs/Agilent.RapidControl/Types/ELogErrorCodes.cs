// Stand-in for the device-control framework's log and error codes that drivers report (outside code).
namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Log codes number from zero in order; KoneNoError shares LogError_Normal's zero.
    /// </summary>
    public enum ELogErrorCodes
    {
        LogError_Normal,
        KoneNoError = LogError_Normal,
        eError,
        esUnknownError,
        LogGenericError,
        LogDataFileNotSpecified,
        LogRunStoppedByUser,
        LOG_ME_PER_CATEGORY_RUN_ABORTED,
        LOG_ME_PER_CATEGORY_RUN_ABORTION_ABORTED,
        LOG_ME_PER_CATEGORY_RUN_ABORTION_FAILED,
        LOG_ME_PER_CATEGORY_RUN_ABORTION_FAILED_OR_ABORTED,
        LOG_ME_PER_CATEGORY_RUN_ABORTION_USER_ABORT,
        CheckSamplePlacement,
        EmptyEluentBottle,
        WarmingUpPump,
        WarmingUpThermostat,
        WarmingUpThermostatCOM,
        WarmingUpThermostatCOM1,
        WarmingUpThermostatCOM2
    }
}
